// Particles that never move on the CPU (ParticleVertexDefinition2): everything is worked out
// from the start values and the age, GameTime less the create time.
uniform vec4 vs_uniforms_vec4[13];
uniform vec4 posFixup;

attribute vec4 vs_accelerationAndVelocity;
attribute vec4 vs_rotationSpinAndStartEndScale;
attribute vec4 vs_startColor;
attribute vec4 vs_endColor;
attribute vec4 vs_position;
attribute vec4 vs_createAndLifeTime;
attribute vec4 vs_translation;

varying vec4 vColor;

// XNA's row-vector product p x M, with M's columns in r0 to r3.
vec4 transform(vec4 p, vec4 r0, vec4 r1, vec4 r2, vec4 r3)
{
	return vec4(dot(p, r0), dot(p, r1), dot(p, r2), dot(p, r3));
}

void main()
{
	float age = vs_uniforms_vec4[12].x - vs_createAndLifeTime.x;
	float t = clamp(age / vs_createAndLifeTime.y, 0.0, 1.0);

	vec2 centre = vs_translation.xy + vs_accelerationAndVelocity.zw * age + vs_accelerationAndVelocity.xy * age * age / 2.0;
	float rotation = vs_rotationSpinAndStartEndScale.x + vs_rotationSpinAndStartEndScale.y * age;
	float scale = mix(vs_rotationSpinAndStartEndScale.z, vs_rotationSpinAndStartEndScale.w, t);

	float s = sin(rotation);
	float c = cos(rotation);
	vec2 corner = vs_position.xy;
	vec2 offset = vec2(corner.x * c - corner.y * s, corner.x * s + corner.y * c) * scale;

	vec4 position = vec4(centre + offset, 0.0, 1.0);
	position = transform(position, vs_uniforms_vec4[0], vs_uniforms_vec4[1], vs_uniforms_vec4[2], vs_uniforms_vec4[3]);
	position = transform(position, vs_uniforms_vec4[4], vs_uniforms_vec4[5], vs_uniforms_vec4[6], vs_uniforms_vec4[7]);
	gl_Position = transform(position, vs_uniforms_vec4[8], vs_uniforms_vec4[9], vs_uniforms_vec4[10], vs_uniforms_vec4[11]);
	vColor = mix(vs_startColor, vs_endColor, t);

	gl_Position.y = gl_Position.y * posFixup.y;
	gl_Position.xy += posFixup.zw * gl_Position.w;
	gl_Position.z = gl_Position.z * 2.0 - gl_Position.w;
}
